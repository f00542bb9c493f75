<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="report_iec.aspx.cs" Inherits="sybevan.reportiec" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>IEC plan: report</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" /> |
            <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Main menu" OnClick="linkPreviousPage_Click" /> |
            <asp:LinkButton ID="linkLogout" runat="server" Text="Log out" OnClick="linkLogout_Click" /></p>
        <h3>IEC plan</h3>
        <p>ULB: <asp:DropDownList ID="ddlULB" runat="server" />
            <asp:Label ID="lblAllULB" runat="server" Text="All ULBs" /> <asp:CheckBox ID="chkAllULB" runat="server" />
            <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" />
            <asp:ImageButton ID="btnExprotExcel" runat="server" AlternateText="Export to Excel" OnClick="btnExprotExcel_Click" /></p>
        <table id="tableReport" runat="server" border="1">
            <tr><th>ULB</th><th>Date</th><th>IEC Materials</th><th>Strategic Location</th><th>Required Number of IEC Materials</th><th>Size of IEC Materials</th><th>Total Quantity Required</th></tr>
        </table>
    </form>
</body>
</html>
