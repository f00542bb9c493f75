<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="reportbwg.aspx.cs" Inherits="sybevan.reportbwg" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Bulk waste generators: report</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" /> |
            <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Main menu" OnClick="linkPreviousPage_Click" /> |
            <asp:LinkButton ID="linkLogout" runat="server" Text="Log out" OnClick="linkLogout_Click" /></p>
        <h3>List of bulk waste generators and processing</h3>
        <p>ULB: <asp:DropDownList ID="ddlULB" runat="server" />
            <asp:Label ID="lblAllULB" runat="server" Text="All ULBs" /> <asp:CheckBox ID="chkAllULB" runat="server" />
            <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" />
            <asp:ImageButton ID="btnExprotExcel" runat="server" AlternateText="Export to Excel" OnClick="btnExprotExcel_Click" /></p>
        <table id="tableReport" runat="server">
            <tr><th>ULB</th><th>Date</th><th>Ward No.</th><th>Category of BWG (RAW/Market/Association/Hotel/Restaurant etc.)</th><th>Name and Location of the Bulk Waste Generator (BWG)</th><th>Quantity of waste (In Kg)</th><th>Wet waste (In Kg)</th><th>Dry waste (In Kg)</th><th>Contact Person Name</th><th>Contact Person Phone No</th><th>Mode of Processing</th><th>If House, Processing Mode</th><th>Processing Capacity per day (In Kg)</th><th>If ULB, Monthly Service Charges Collected (Amount in Rs.)</th></tr>
        </table>
    </form>
</body>
</html>
