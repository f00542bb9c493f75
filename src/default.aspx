<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="default.aspx.cs" Inherits="sybevan._Default" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Solid waste management</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:HiddenField ID="strULBCode" runat="server" />
        <asp:HiddenField ID="strULBName" runat="server" />
        <asp:HiddenField ID="strRole" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" /> |
            <a href="ChangePassword.aspx">Change password</a> |
            <asp:LinkButton ID="linkLogout" runat="server" Text="Log out" OnClick="linkLogout_Click" /></p>
        <h3>Dashboards</h3>
        <ul>
            <li><a href="dashboard.aspx">Legacy waste dashboard</a></li>
            <li><a href="DashBoardULB.aspx">Legacy waste dashboard by ULB</a></li>
            <li><a href="CHART.aspx">Chart</a></li>
            <li><a href="dashboard2.aspx">Dashboard 2</a></li>
            <li><a id="AA99" runat="server" href="dashboard2.aspx">CVC dashboard</a></li>
        </ul>
        <h3>Plans</h3>
        <ul>
            <li>Conservancy plan: <a href="dataentry.aspx">entry</a>, <a href="dataentryedit.aspx">edit</a>, <a href="dataentryconservancy.aspx">estimate form</a></li>
            <li>Drain cleaning plan: <a href="dataentrydc.aspx">entry</a>, <a href="dataentrydcedit.aspx">edit</a></li>
            <li>Bulk waste generators: <a href="dataentrybwg.aspx">entry</a>, <a href="dataentrybwgedit.aspx">edit</a>, <a href="reportbwg.aspx">report</a></li>
            <li>CB plan: <a href="dataentrycb.aspx">entry</a>, <a href="dataentrycbedit.aspx">edit</a>, <a href="reportcb.aspx">report</a></li>
            <li>Enumeration of households: <a href="dataentryeh.aspx">entry</a>, <a href="dataentryehedit.aspx">edit</a>, <a href="reporteh.aspx">report</a></li>
            <li>IEC plan: <a href="dataentryiecplan.aspx">entry</a>, <a href="dataentryiecplanedit.aspx">edit</a>, <a href="report_iec.aspx">report</a></li>
            <li>Nirmal Sathi households: <a href="nirmalsathihh.aspx">entry</a></li>
            <li>House-to-house plan: <a href="dataentrytr.aspx">entry</a>, <a href="dataentrytredit.aspx">edit</a>, <a href="reporttr.aspx">report</a></li>
            <li>Vehicle deployment plan: <a href="dataentryvehicle.aspx">entry</a>, <a href="dataentryvcedit.aspx">edit</a>, <a href="reportvc.aspx">report</a></li>
            <li>Vehicles: <a href="Data_Entry_vchl_master.aspx">vehicle master</a>, <a href="dataentryvchlsrvdtl.aspx">service entry</a>, <a href="dataentryvchlsrvdtledit.aspx">service edit</a>, <a href="reportvchmstdtl.aspx">report</a></li>
        </ul>
        <h3>Scale-up plan, fresh waste</h3>
        <ul>
            <li>ULB master: <a href="dataentrysclplanfrshwaste_master.aspx">entry</a>, <a href="dataentrysclplanfrshwaste_masteredit.aspx">edit</a>, <a href="reportscaleupplanfreshwaste.aspx">report</a></li>
            <li>Programme coordinators: <a href="dataentrysclplanfrshwaste_master_pc.aspx">entry</a>, <a href="dataentrysclplanfrshwaste_master_pcedit.aspx">edit</a>, <a href="reportscaleupplanfreshwaste_pc.aspx">report</a></li>
            <li>15th Finance Commission funds: <a href="dataentrysclplanfrshwaste_fifteenthfincomedit.aspx">edit</a></li>
            <li>Waste collection: <a href="dataentrysclplanfrshwaste_wastecollection.aspx">entry</a>, <a href="dataentrysclplanfrshwaste_wastecollectionedit.aspx">edit</a>, <a href="reportscaleupplanhtohcollection.aspx">report</a></li>
            <li>Processing and disposal: <a href="dataentrysclplanfrshwaste_qntyprocddisposal.aspx">entry</a>, <a href="dataentrysclplanfrshwaste_qntyprocddisposaledit.aspx">edit</a></li>
            <li>IEC plan: <a href="dataentrysclplanfrshwaste_iecplan.aspx">entry</a>, <a href="dataentrysclplanfrshwaste_iecplanedit.aspx">edit</a></li>
            <li>Capacity building plan: <a href="dataentrysclplanfrshwaste_cbplan.aspx">entry</a>, <a href="dataentrysclplan_frshwaste_cbuserplanedit.aspx">edit</a></li>
        </ul>
        <h3>Scale-up plan, legacy waste</h3>
        <ul>
            <li>Dumpsite master: <a href="dataentrysclplanlegacywaste_master.aspx">entry</a>, <a href="dataentrysclplanlegacywaste_masteredit.aspx">edit</a></li>
            <li>Daily details: <a href="dataentrysclplanlegacywaste_detail.aspx">entry</a></li>
            <li>Reports: <a href="reportscaleupplanlegacywaste.aspx">master</a>, <a href="reportscaleupplanlegacywaste_dtl.aspx">details</a>, <a href="reportscaleupplanlegacywaste_dtlmstr.aspx">details with master</a>, <a href="reportscaleupplanlegacywaste_dtlrdf.aspx">RDF</a></li>
        </ul>
        <h3>Ancillary works</h3>
        <ul>
            <li>Dumpsites: <a href="ancillarydumpsiteentry.aspx">entry</a>, <a href="ancillarydumpsiteedit.aspx">edit</a>, <a href="ancillarydumpsitereport.aspx">report</a></li>
            <li>Work details: <a href="ancillaryworkdetailsentry.aspx">entry</a>, <a href="ancillaryworkdetailsedit.aspx">edit</a>, <a href="ancillaryworkdetailsreport.aspx">report</a></li>
            <li>AA&amp;FS: <a href="ancillaryaafsentry.aspx">entry</a>, <a href="ancillaryaafsedit.aspx">edit</a>, <a href="ancillaryaafsreport.aspx">report</a></li>
            <li>Tenders: <a href="AncillaryTenderEntry.aspx">entry</a>, <a href="ancillarytenderedit.aspx">edit</a>, <a href="ancillarytenderreport.aspx">report</a></li>
            <li>Work orders: <a href="ancillaryworkorderentry.aspx">entry</a>, <a href="ancillaryworkorderedit.aspx">edit</a>, <a href="ancillaryworkorderreport.aspx">report</a></li>
            <li>Physical status: <a href="ancillaryphysicalstatusentry.aspx">entry</a>, <a href="ancillaryphysicalstatusedit.aspx">edit</a>, <a href="ancillaryphysicalstatusreport.aspx">report</a></li>
            <li>RA bills: <a href="ancillaryrabillentry.aspx">entry</a>, <a href="ancillaryrabilledit.aspx">edit</a>, <a href="ancillaryrabillreport.aspx">report</a></li>
            <li>Final bills: <a href="ancillaryfinalbillentry.aspx">entry</a>, <a href="ancillaryfinalbilledit.aspx">edit</a>, <a href="ancillaryfinalbillreport.aspx">report</a></li>
        </ul>
        <h3>Assets and attendance</h3>
        <ul>
            <li>Assets: <a href="assetregister.aspx">register</a>, <a href="assetregisteredit.aspx">edit</a>, <a href="assetregisterdelete.aspx">delete</a>, <a href="assetregisterreport.aspx">report</a></li>
            <li>Attendance: <a href="AttendanceUpload.aspx">upload</a>, <a href="attendancereport.aspx">report</a></li>
        </ul>
    </form>
</body>
</html>
