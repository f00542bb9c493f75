<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ancillarytenderreport.aspx.cs" Inherits="sybevan.ancillarytenderreport" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Ancillary works: tender report</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" /> |
            <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Main menu" OnClick="linkPreviousPage_Click" /> |
            <asp:LinkButton ID="linkLogout" runat="server" Text="Log out" OnClick="linkLogout_Click" /></p>
        <h3>Ancillary works: tender report</h3>
        <p>ULB: <asp:DropDownList ID="ddlULB" runat="server" />
            <asp:Label ID="lblAllULB" runat="server" Text="All ULBs" /> <asp:CheckBox ID="chkAllULB" runat="server" />
            <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" />
            <asp:LinkButton ID="Linkdownload" runat="server" Text="Download CSV" OnClick="linkDownload_Click" />
            <asp:ImageButton ID="btnExprotExcel" runat="server" AlternateText="Export to Excel" OnClick="btnExprotExcel_Click" /></p>
        <table id="tableReport" runat="server" border="1">
            <tr><th>ULB</th><th>Dumpsite Location</th><th>Name of the Work</th><th>Vetted Amount</th><th>AA&amp;FS Memo No.</th><th>AA&amp;FS Memo Date</th><th>AA&amp;FS Amount</th><th>Tender invited</th><th>Tender Amount</th><th>Tender Call</th><th>Tender ID</th><th>Tender NIT No.</th><th>Tender NIT Date</th><th>No. of Bidders participated</th><th>Tender Finalized</th><th>L1 Bidder</th></tr>
        </table>
    </form>
</body>
</html>
