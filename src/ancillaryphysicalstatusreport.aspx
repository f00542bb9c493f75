<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ancillaryphysicalstatusreport.aspx.cs" Inherits="sybevan.ancillaryphysicalstatusreport" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Ancillary work: physical status report</title>
    <script type="text/javascript">
        function openNewWin(url) { window.open(url, '_blank', 'width=800,height=600,resizable=yes,scrollbars=yes'); }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" /> |
            <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Main menu" OnClick="linkPreviousPage_Click" /> |
            <asp:LinkButton ID="linkLogout" runat="server" Text="Log out" OnClick="linkLogout_Click" /></p>
        <h3>Ancillary work: physical status report</h3>
        <p>ULB: <asp:DropDownList ID="ddlULB" runat="server" />
            <asp:Label ID="lblAllULB" runat="server" Text="All ULBs" /> <asp:CheckBox ID="chkAllULB" runat="server" /></p>
        <p><asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" />
            <asp:LinkButton ID="Linkdownload" runat="server" Text="Download CSV" OnClick="linkDownload_Click" />
            <asp:ImageButton ID="btnExprotExcel" runat="server" AlternateText="Export to Excel" OnClick="btnExprotExcel_Click" /></p>
        <table id="tableReport" runat="server">
            <tr><th>ULB</th><th>Dumpsite</th><th>Name of the Work</th><th>Work Order No.</th><th>Work Started</th><th>Commencement Date</th><th>Date - Work in progress</th><th>% of Work in progress</th><th>Pre-work photo</th><th>During-work photo</th><th>Post-work photo</th><th>Work Completed</th><th>Tentative Timeline (If No)</th><th>Actual Date (If yes)</th></tr>
        </table>
    </form>
</body>
</html>
