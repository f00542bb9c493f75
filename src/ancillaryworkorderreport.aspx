<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ancillaryworkorderreport.aspx.cs" Inherits="sybevan.ancillaryworkorderreport" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Ancillary work: work order report</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" /> |
            <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Main menu" OnClick="linkPreviousPage_Click" /> |
            <asp:LinkButton ID="linkLogout" runat="server" Text="Log out" OnClick="linkLogout_Click" /></p>
        <h3>Ancillary work: work order report</h3>
        <p>ULB: <asp:DropDownList ID="ddlULB" runat="server" />
            <asp:Label ID="lblAllULB" runat="server" Text="All ULBs" /> <asp:CheckBox ID="chkAllULB" runat="server" /></p>
        <p><asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" />
            <asp:LinkButton ID="Linkdownload" runat="server" Text="Download CSV" OnClick="linkDownload_Click" />
            <asp:ImageButton ID="btnExprotExcel" runat="server" AlternateText="Export to Excel" OnClick="btnExprotExcel_Click" /></p>
        <table id="tableReport" runat="server">
            <tr><th>ULB</th><th>Dumpsite Location</th><th>Name of the Work</th><th>Tender ID</th><th>Tender NIT No.</th><th>Tender NIT Date</th><th>Tender Amount</th><th>Workorder issued</th><th>Workorder No.</th><th>Workorder Date</th><th>Workorder Amount</th><th>Timeline for work completion</th></tr>
        </table>
    </form>
</body>
</html>
